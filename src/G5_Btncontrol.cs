/*
 * Handles mouse clicks in the G5 game by raycasting into the scene on button release. The hit
 * object's tag or name decides the action: answering, replaying the question or tip sound, or
 * leaving the game.
 */
using UnityEngine;

public class G5_Btncontrol : MonoBehaviour {
	
	
	 public G5_soundcontrol soundcon;

	 private Ray ray;
	
	 private RaycastHit hit;
	
	 private Vector3 mousepos;
	
     private Vector3 cameramousepos;
	
	 private Camera g_camera;
	
	 void Start () {
     	g_camera = Camera.main;
	}
	
	void Update () {
   		     
		mousepos = Input.mousePosition;// 取得滑鼠的螢幕座標
     
		// The world point is taken at z -100, and the ray then runs forward along +z up to 2000
		// units.
		cameramousepos = g_camera. ScreenToWorldPoint(new Vector3(mousepos.x, mousepos.y, -100f));  //設定攝影機拖矩//射線起點：滑鼠當前螢幕轉換世界坐標
		
		if(Input.GetButtonUp("Fire1"))  
		{  
	    	ray = new Ray (cameramousepos , Vector3.forward);//射線設定  
	    	if(  Physics.Raycast( ray.origin, ray.direction , out hit ,2000f))  
	    	{ 
		   		// Answer objects play a click, mask further input, and disable their collider so
		   		// the same answer cannot be submitted twice. They then pass the correctness flag
		   		// and position to Anstest.
		   		if(hit.collider.tag == "ans")
		   		{	
					soundcon.playUIsound("SFX_Click");
					base.gameObject.GetComponent<G5_MainGame>().openmask();
		   			G5_ansboard ansnum = hit.collider.gameObject.GetComponent<G5_ansboard>();
		   			hit.collider.enabled = false;
					
					base.gameObject.GetComponent<G5_MainGame>().Anstest(
						ansnum.rightorwrong,
						hit.collider.gameObject, 
						hit.collider.transform.position.x, 
						hit.collider.transform.position.y);
		  		
		   		}
				
				if(hit.collider.name == "soundboard")
		   		{	
					soundcon.playques();
		   		}
				
				if(hit.collider.name == "soundred")
		   		{	
					soundcon.playquestip();
		   		}
				
				if(hit.collider.name == "btnback"){
					
					G5_MainGame.Maingameobject.GetComponent<G5_MainGame>().leavegame();
					
				}
				
			
			}
		}

	}
}

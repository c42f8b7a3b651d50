/*
 * Handles clicks on release of Fire1. The mouse point is turned into a world point, a ray is cast
 * forward up to 2000 units, and the hit collider's tag or name picks the action. Answer boards
 * send their right-or-wrong flag, object and position to G4_MainGame. Named boards play the
 * question or tip sound, or leave the game.
 */
using UnityEngine;

public class G4_Btncontrol : MonoBehaviour {
    public G4_soundcontrol soundcon;
    
    private Ray ray;
    
    private Vector3 mousepos;
    
    private Vector3 cameramousepos;
    //得到点击物体区分开按的是谁
    RaycastHit hit= new RaycastHit();
    
    private Camera g_camera;
	

    // Use this for initialization
    void Start()
    {
        g_camera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {

        mousepos = Input.mousePosition;

        // The z of -100 sets how far from the camera the point is placed, and that point is where
        // the forward ray starts.
        cameramousepos = g_camera.ScreenToWorldPoint(new Vector3(mousepos.x, mousepos.y, -100.0f));



        //取出点击的位置
        if (Input.GetButtonUp("Fire1"))
        {

            ray = new Ray(cameramousepos, Vector3.forward);
            
              if(Physics.Raycast(ray.origin,ray.direction, out hit,2000))
			  {
                if(hit.collider.tag == "ans")//区分选项按钮和其他按钮
                {
                  
					soundcon.playUIsound("SFX_Click");
                    //通知管理器打开信息栏
                    gameObject.GetComponent<G4_MainGame>().openmask();
                    Debug.Log(hit.collider.name);
                    //通知管理器得到答案答案
                    G4_ansboard ansboard4 = hit.collider.gameObject.GetComponent<G4_ansboard>();
                    // The collider is disabled before Anstest runs, so later rays can no longer
                    // hit this board.
                    hit.collider.enabled = false;//避免多次点击
                    gameObject.GetComponent<G4_MainGame>().Anstest(ansboard4.rightorwrong,hit.collider.gameObject ,hit.collider.transform.position.x
                                                                                         ,hit.collider.transform.position.y);
                }
                if(hit.collider.name == "soundboard")
                {
                    soundcon.playques();
                }
				
				if(hit.collider.name == "soundred")
                {
                    soundcon.playquestip();
                }
              	if(hit.collider.name == "btnback")
              	{
                  G4_MainGame.Maingameobject.GetComponent<G4_MainGame>().leavegame();
              	}

			  }
           
        }

    }

    
}

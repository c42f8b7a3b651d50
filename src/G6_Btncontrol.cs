/*
 * On each button release, casts a ray from the cursor's world point and acts on what it hits:
 * answer boards, the two sound buttons or the back button.
 */
using UnityEngine;

public class G6_Btncontrol : MonoBehaviour {
	public G6_soundcontrol soundcon;
	Ray ray;
	RaycastHit hit = new RaycastHit();
	
	Vector3 mousepos;
	Vector3 cameramousepos;
	
	Camera g_camera;
	// Use this for initialization
	void Start () {
		g_camera = Camera.main;
	
	}
	
	// Update is called once per frame
	void Update () {
		mousepos = Input.mousePosition;
		// The cursor is converted at z -100, and the ray runs along +z for up to 2000 units.
		cameramousepos = g_camera.ScreenToWorldPoint(new Vector3(mousepos.x,mousepos.y,-100));
		if (Input.GetButtonUp("Fire1")) {
			ray = new Ray(cameramousepos,Vector3.forward);
			if (Physics.Raycast(ray.origin, ray.direction, out hit, 2000)) {
				if(hit.collider.tag == "ans"){
								soundcon.playUIsound("SFX_Click");
								this.gameObject.GetComponent<G6_MainGame>().openmask();
								G6_ansboard anscollider = hit.collider.gameObject.GetComponent<G6_ansboard>();
								// The board's collider is disabled before Anstest so it cannot be
								// chosen twice; the mask is opened first.
								hit.collider.enabled = false;
								this.gameObject.GetComponent<G6_MainGame>().Anstest(anscollider.rightorwrong,hit.collider.gameObject,hit.collider.transform.position.x,hit.collider.transform.position.y,hit.collider.gameObject.GetComponent<G6_ansboard>().MonsterAni);
							}
							if(hit.collider.name == "soundboard"){
								soundcon.playques();
							}
							if(hit.collider.name == "soundred"){
								soundcon.playquestip();
							}
							if(hit.collider.name == "btnback"){
								G6_MainGame.Maingameobject.GetComponent<G6_MainGame>().leavegame();
							}
			}
			
		}
	
	}
}

/*
 * Each frame, reads the pointer. On Fire1 release, it casts a ray forward from the pointer's world
 * position and acts on the first collider hit, by tag for answers and by name for sound, tip and
 * back buttons.
 */
using UnityEngine;

public class G3_Btncontrol : MonoBehaviour {

	public G3_soundcontrol soundcon;
	
	private Ray ray;
	private RaycastHit hit = new RaycastHit();
	private Vector3 mousepos;
	private Vector3 cameramousepos;
	private Camera g_camera;
	
	void Start ()
	{
		g_camera = Camera.main;
	}
	
	void Update ()
	{
		mousepos = Input.mousePosition;
		// A z of -100 is passed so the ray starts in front of the scene.
		cameramousepos = g_camera.ScreenToWorldPoint(new Vector3(mousepos.x,mousepos.y,-100));
		
		if(Input.GetButtonUp("Fire1")){
			ray = new Ray(cameramousepos, Vector3.forward);
			if(Physics.Raycast(ray.origin, ray.direction, out hit, 2000))
			{
				if(hit.collider.tag == "ans")
				{
					Debug.Log(hit.collider.name);
					G3_ansboard ansboradcon = hit.collider.gameObject.GetComponent<G3_ansboard>();
					// The answer's collider is disabled so the same answer can't be chosen twice.
					hit.collider.enabled = false;
					// For a wrong answer, the mask opens before Anstest runs.
					if(!ansboradcon.rightorwrong)
						gameObject.GetComponent<G3_MainGame>().openmask();
					gameObject.GetComponent<G3_MainGame>().Anstest(ansboradcon.rightorwrong,hit.collider.gameObject,hit.collider.transform.position.x);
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
					Teleportation.Goto("Lobby");
				}
			}
		}
	}
}

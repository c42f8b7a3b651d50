/*
 * Shows a quiz result. ChangeTitle sets the text, plays the star particles and counts the star
 * number up from 0 over one second through iTween calls to changestarnum. Each frame, releasing
 * Fire1 over the object named gobackbtn sends the player to the Lobby.
 */
using UnityEngine;

public class QuizSuccessBoard : MonoBehaviour {
	
	private Ray ray;
	private Vector3 mousepos;
	private Vector3 cameramousepos;
	private Camera g_camera;
	public UILabel Contenttext;
	public TextMesh StarNum;
	public ParticleSystem StarPart;
	private RaycastHit hit = new RaycastHit();
	
	// Use this for initialization
	void Start () {
		g_camera = Camera.main;
		
	}
	
	public void ChangeTitle(string Content,int StarNum){
		Contenttext.text = Content;
		StarPart.Play();
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",StarNum,"time",1,"easetype",iTween.EaseType.linear,"onupdate","changestarnum","onupdateTarget",gameObject));
	}
	
	// Update is called once per frame
	void Update () {
		mousepos = Input.mousePosition;
	        // The mouse position becomes a world point on the main camera, and a ray is then cast
	        // from it along +Z for up to 2000 units.
	        cameramousepos = g_camera.ScreenToWorldPoint(new Vector3(mousepos.x,mousepos.y,-100));
	        if(Input.GetButtonUp("Fire1"))
	        {
	            ray = new Ray(cameramousepos, Vector3.forward);
	            if (Physics.Raycast(ray.origin,ray.direction, out hit, 2000) && hit.collider.name == "gobackbtn")
				{
					Teleportation.Goto("Lobby");
				}
		}
	}
	
	void changestarnum(float p){
		StarNum.text = Mathf.FloorToInt(p).ToString();
	}
}

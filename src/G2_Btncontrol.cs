/*
 * Turns mouse-button releases into taps on the scene. A ray from the pointer picks an answer
 * board, a sound button or the back button, and each hit is forwarded to G2_MainGame or
 * G2_soundcontrol. For an answer it shows the mask and disables the board's collider before
 * G2_MainGame.Anstest runs. The back button either opens a confirm box or leaves the game.
 */
using UnityEngine;

public class G2_Btncontrol : MonoBehaviour {
	public G2_soundcontrol soundcon;
	private Ray ray;
	private Vector3	mousepos;
	private Vector3 cameramousepos;
	private Camera g_camera;
	private RaycastHit hit = new RaycastHit();
	// Use this for initialization
	void Start () {
		g_camera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		mousepos = Input.mousePosition;
		// The ray starts at world z -100 and runs along +z for 2000 units, so colliders must lie
		// within that depth range to be hit.
		cameramousepos = g_camera.ScreenToWorldPoint (new Vector3(mousepos.x,mousepos.y,-100));
		if(Input.GetButtonUp("Fire1"))
		{
			ray = new Ray(cameramousepos, Vector3.forward);
			//Physics.Raycast(子弹起始点，子弹方向，碰撞到的点，射程)；
			if (Physics.Raycast(ray.origin,ray.direction, out hit,2000))
			{
				if(hit.collider.tag=="ans")
				{
					soundcon.playUIsound("SFX_Click");
					gameObject.GetComponent<G2_MainGame>().openmask();
					Debug.Log(hit.collider.name);
					G2_ansboard ansboardob = hit.collider.gameObject.GetComponent<G2_ansboard>();
					// Disabling the collider stops the same board from being answered twice.
					hit.collider.enabled = false;
					gameObject.GetComponent<G2_MainGame>().Anstest(ansboardob.rightorwrong,hit.collider.gameObject
					                                                   ,hit.collider.transform.position.x);
				}

				if(hit.collider.name=="soundboard"){
					soundcon.playques();
				}

				if(hit.collider.name=="soundred"){
					soundcon.playquestip();
				}

				if(hit.collider.name=="btnback"){
					// In fast-login mode the back button asks first. The box's button skips the
					// pretest and opens its report scene instead of the lobby.
					if(QuizSaveData.IsFastLogin == 1)
					{
						calloutpretestbox();
					}else{
						G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().leavegame();
					}
				}
			}
		}
	}

	private void calloutpretestbox()
	{
		UIMessageBox box = UIAlert.AddUIMessageBox("WWW/UILargeMessageBox");
		
		UIMessageBoxButton button = box.AddButton<UIMessageBoxButton>();
		button.ResourcePath = "WWW/UIMessageBoxButton";
		button.Text = Daemon<CommonData>.Instance.UIContent(800001);
		button.OnClick += OnBackClick;
		
		UIMessageBoxTextContent content = box.AddContent<UIMessageBoxTextContent>();
		content.ResourcePath = "WWW/UIMessageBoxTextLeftContent";
		content.Text = Daemon<CommonData>.Instance.UIContent(800002);
		
		box.Show();
	}
	private void OnBackClick()
	{
		QuizSaveData.flowControl = QuizFlowControl.SkipExperiencePretest;
		Teleportation.Goto("ExperiencePretestReport");
	}
}

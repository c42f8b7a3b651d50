/*
 * Each frame, checks for a mouse or touch release, casts a ray from the pointer's world position
 * and acts on what it hits. Answer boards go to G1_MainGame.Anstest and sound boards to
 * G1_soundcontrol. The back button goes either to the Lobby or, for fast login, to a message box
 * whose button leads to the pretest report.
 */
using UnityEngine;
using LWF;

public class G1_Btncontrol : MonoBehaviour {
	Ray ray;
	public G1_soundcontrol soundcon;
	RaycastHit hit;
	Vector3 mousepos;
	Vector3 cameramousepos;
	Camera g_camera;
	
	void Start(){
		g_camera=Camera.main;
	}
	void Update () {
		mousepos=Input.mousePosition;
		// The ray starts at this world point and runs along +z for up to 2000 units, so colliders
		// must lie ahead of it on z.
		cameramousepos=g_camera.ScreenToWorldPoint(new Vector3(mousepos.x,mousepos.y,-100));
		
		if(Input.GetButtonUp ("Fire1")){
			ray = new Ray(cameramousepos, Vector3.forward);
			if(Physics.Raycast(ray.origin, ray.direction, out hit,2000)){
				//======== 答案選項=========
				if(hit.collider.tag == "ans"){
					Debug.Log(hit.collider.name);
					int touchid=findmonkeyid(hit.collider.transform.position.x);
					G1_ansboard btnans=hit.collider.gameObject.GetComponent<G1_ansboard>();
					gameObject.GetComponent<G1_MainGame>().Anstest(btnans.rightorwrong,touchid,hit.collider.gameObject,hit.collider.transform.position.x);
				}
				if(hit.collider.name=="soundboard"){//題目聲音
					soundcon.playques();
				}
				if(hit.collider.name=="soundred"){//提示聲音
					soundcon.playquestip();
				}
				if(hit.collider.name=="btnback"){//返回按鈕
					if (QuizSaveData.IsFastLogin == 1) {
						calloutpretestbox();
					} else {
						Teleportation.Goto("Lobby");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Maps an x position to one of five columns split at -300, -100, 100 and 300; for example
	/// x=-150 gives 1 and x=300 gives 4.
	/// </summary>
	int findmonkeyid(float x){//找出點到選項的位置
		if(x<-300){
			return 0;
		}else if(x<-100){
			return 1;
		}else if(x<100){
			return 2;
		}else if(x<300){
			return 3;
		}else{
			return 4;
		}
	}
	public void lalatest(){
		
	}
	
	private void calloutpretestbox(){
		
		UIMessageBox MessageBox=UIAlert.AddUIMessageBox("WWW/UILargeMessageBox");
		
		UIMessageBoxButton Btnok_gobackMainPage=MessageBox.AddButton<UIMessageBoxButton>();
		Btnok_gobackMainPage.ResourcePath="WWW/UIMessageBoxButton";
		Btnok_gobackMainPage.Text=Daemon<CommonData>.Instance.UIContent( 800001 );
		
		Btnok_gobackMainPage.OnClick+=OnBackClick;
		
		UIMessageBoxTextContent MessageBox_text=MessageBox.AddContent<UIMessageBoxTextContent>();
		MessageBox_text.ResourcePath="WWW/UIMessageBoxTextLeftContent";
		MessageBox_text.Text=Daemon<CommonData>.Instance.UIContent( 800002 );
		
		MessageBox.Show();
		
	}
	
	void OnBackClick(){
		QuizSaveData.flowControl = QuizFlowControl.SkipExperiencePretest;
		Teleportation.Goto ("ExperiencePretestReport");
	}
}

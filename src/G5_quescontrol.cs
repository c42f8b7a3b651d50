/*
 * Presents the current question and moves its parts on and off screen. setquesblocktexture fills
 * the picture blocks, the question sound or the text, plus the optional tip sound, from
 * G5_loadassetbundle's mResources. setquesinit parks the blocks 1500 units left, and the in
 * methods move them back on screen with iTween. When the question bar arrives, the tip plays; for
 * sound questions, the question sound follows once the tip ends.
 */
using UnityEngine;

public class G5_quescontrol : MonoBehaviour {
	public Transform[] quespic;
	public Renderer[] quesren;

	public UILabel questip;
	public GameObject quesbar;
	public GameObject voiceblock;
	public G5_soundcontrol Soundcon;
	public G5_loadassetbundle Assetresource;
	
	public UILabel questxt;

	public void setquesblocktexture(){
		if (G5_MainGame.qtype == "P") {
			questxt.text = string.Empty;
			for (int i = 0; i < G5_MainGame.quesarray.Count; i++) {
				string quizgon = (string)G5_MainGame.quesarray[i];
				int indexofquizgon = quizgon.IndexOf(".jpg");
				
				// quesren needs at least as many renderers as there are question pictures; keys
				// drop ".jpg" and what follows it.
				quesren[i].material.SetTexture(0,  Assetresource.mResources[quizgon.Substring(0,indexofquizgon)] as Texture2D);
			}
		}
		else if (G5_MainGame.qtype == "S") {
			questxt.text = string.Empty;
			// Sound questions use only the first entry of quesarray.
			string quizlmp3 = (string)G5_MainGame.quesarray[0];
			int indexofquizlmp3 = quizlmp3.IndexOf(".mp3");
			print(quizlmp3.Substring(0,indexofquizlmp3) + "...............................");
			Soundcon.quessound = Assetresource.mResources[quizlmp3.Substring(0,indexofquizlmp3)] as AudioClip;
		}
		else {
			questxt.gameObject.SetActive(true);
			questxt.text = (string)G5_MainGame.quesarray[0];
		}
		string qd = G5_MainGame.questipsound;
		int qds = qd.IndexOf (".mp3");
		if (qds > 0) {
			Soundcon.questip = Assetresource.mResources[qd.Substring(0,qd.IndexOf (".mp3"))] as AudioClip;
		} else {
			Soundcon.questip = null;
		}
		questip.text = "题目说明:"+G5_MainGame.questip;
	}
	
	public void quesbarin(){
		iTween.MoveTo(quesbar, iTween.Hash("y", -295, "time", 1,"easeType",iTween.EaseType.linear,"oncomplete","barinover","oncompletetarget",this.gameObject));
	}
	public void quesbarout(){
		iTween.MoveTo(quesbar, iTween.Hash("y", -600, "time", 1,"easeType",iTween.EaseType.linear));
	}
	void barinover(){
		G5_MainGame.Maingameobject.GetComponent<G5_MainGame>().closemask();
		Soundcon.canplay = true;
		Soundcon.playquestip();
		if (G5_MainGame.qtype == "S") {
			Soundcon.canplay = false;
			// A rotation with no target angle serves only as a timer of the tip's length (zero
			// with no tip), holding canplay false until playques runs.
			iTween.RotateTo(gameObject,iTween.Hash("time",Soundcon.questip != null ? Soundcon.questip.length : 0f,"oncomplete","playques","oncompletetarget",this.gameObject));
		}
	}
	void playques(){
		Soundcon.canplay = true;
		Soundcon.playques ();
	}
	public void quesblockin(int i){
		iTween.MoveTo(quespic[i].gameObject, iTween.Hash("x",quespic[i].position.x+1500, "time", 1,"easeType",iTween.EaseType.linear));
		iTween.RotateTo(quespic[i].gameObject, iTween.Hash("z",-1800, "time", 1,"easeType",iTween.EaseType.linear));
	}
	public void quesblockallin(){
		Soundcon.playUIsound("SFX_Qin");
		int i = G5_MainGame.quesarray.Count;
		
		// Another target-less rotation that waits one second, the length of the block moves,
		// before inover stops the UI sound.
		iTween.RotateTo(gameObject,iTween.Hash("time",1,"oncomplete","inover","oncompletetarget",this.gameObject));
		for(int j = 0; j<i ;j++){
			iTween.MoveTo(quespic[j].gameObject, iTween.Hash("x",quespic[j].position.x+1500, "time", 1,"easeType",iTween.EaseType.linear));
			iTween.RotateTo(quespic[j].gameObject, iTween.Hash("z",-1800, "time", 1,"easeType",iTween.EaseType.linear));
		}
	}
	void inover(){
		Soundcon.UIsoundsource.Stop();
	}
	public void quesblockallout(){
		int i = G5_MainGame.quesarray.Count;
		for(int j = 0; j<i ;j++){
			iTween.MoveTo(quespic[j].gameObject, iTween.Hash("y",-600, "time", 1,"easeType",iTween.EaseType.linear));
		}
		iTween.MoveTo(voiceblock, iTween.Hash("y", -600, "time", 1,"easeType",iTween.EaseType.linear));
	}
	public void setquesinit(){
		for(int j = 0,i= G5_MainGame.quesarray.Count; j < i ;j++){
			// Blocks sit 126 apart, centred on x 0 once moved in; for 3 blocks the start is -(55*2
			// + 8*2) = -126, giving -126, 0 and 126 before the -1500 offset.
			quespic[j].position = new Vector3(0-(55*(i-1)+8*(i-1))+126*j-1500,-325,quespic[j].position.z);
		}
		voiceblock.transform.position = new Vector3(-1500f,-325,-300f);
	}
	public void voiceblockin(){
		Soundcon.playUIsound("SFX_Qin");
		iTween.MoveTo(voiceblock, iTween.Hash("x", 0, "time", 1,"easeType",iTween.EaseType.linear));
		iTween.RotateTo(voiceblock, iTween.Hash("z",-1800, "time", 1,"easeType",iTween.EaseType.linear,"oncomplete","inover","oncompletetarget",this.gameObject));
		
	}
}

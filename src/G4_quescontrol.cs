/*
 * Lays out and animates the question area for one round and pulls its pictures, sounds and text
 * out of G4_loadassetbundle.mResources. It uses the same extension-stripped keys that the loader
 * built. The question data comes from G4_MainGame statics. Sound playback goes through
 * G4_soundcontrol, whose canplay flag these methods switch to control when the question clip may
 * start. iTween oncomplete callbacks chain the steps: barinover runs once the bar has arrived, and
 * for sound questions playques follows after the tip clip's length.
 */
using UnityEngine;
using System;
using LitJson;

public class G4_quescontrol : MonoBehaviour {
	
	public G4_soundcontrol Soundcon;
	public G4_loadassetbundle Assetresource;
	
	public Transform[] quespic;
	public Renderer[] quesren;
	public UILabel questip;

	public UILabel questxt;
	
	public GameObject quesbar;
	public GameObject voiceblock;

	public void setquesblocktexture()
	{
		
		 // For picture questions, quesren needs at least quesarray.Count renderers. Each picture
		 // is looked up by its file name without ".jpg".
		 if(G4_MainGame.qtype == "P")
		 {
			questxt.text = string.Empty;
			for( int i = 0 ; i < G4_MainGame.quesarray.Count ; i ++ ){
				
				string qurl = (string)G4_MainGame.quesarray[i];
				
				int qpos = qurl.IndexOf(".jpg");
				
				quesren[i].material.SetTexture(0,Assetresource.mResources[qurl.Substring(0 , qpos)] as Texture2D);
			} 
		 }
		 else if(G4_MainGame.qtype == "S")
		 {
			questxt.text = string.Empty;
			
			string surl = (string)G4_MainGame.quesarray[0];
				
			int spos = surl.IndexOf(".mp3");
			Debug.Log(surl.Substring(0 , spos) + "...............................");
			Soundcon.quessound = Assetresource.mResources[surl.Substring(0 , spos)] as AudioClip;	
		 }
		 else
		 {
			questxt.gameObject.SetActive(true);
			questxt.text = (string)G4_MainGame.quesarray[0];	
		 }
		
		 // The tip sound is set for every question type, and its key is found the same way as in
		 // the loader's addqtipbundle.
		 string qdurl = G4_MainGame.questipsound;
 
		 int qdpos = qdurl.IndexOf(".mp3");
		 Soundcon.questip = Assetresource.mResources[qdurl.Substring(0 , qdpos)] as AudioClip;
		 questip.text = "题目说明:" + G4_MainGame.questip;
	}
	
	public void quesbarin()
	{
		// Moves the bar in over one second and then calls barinover on this object.
		iTween.MoveTo(quesbar,iTween.Hash("y",-295 ,"time",1,"easeType",iTween.EaseType.linear,"oncomplete","barinover","oncompletetarget",this.gameObject));
	}
	
	public void quesbarout()
	{
		iTween.MoveTo(quesbar,iTween.Hash("y",-600 ,"time",1,"easeType",iTween.EaseType.linear));
	}
	
	void barinover()
	{
		G4_MainGame.Maingameobject.GetComponent<G4_MainGame>().closemask();
		Soundcon.canplay = true;
		Soundcon.playquestip();
		
		// For sound questions, canplay is dropped after the tip starts so that the question clip
		// cannot be started by hand. A RotateTo with no rotation target serves only as a timer
		// lasting the tip clip's length, after which playques re-enables playback.
		if (G4_MainGame.qtype == "S")
		{
			Soundcon.canplay = false;
			iTween.RotateTo(this.gameObject, iTween.Hash("time" , Soundcon.questip.length , "oncomplete" , "playques" , "oncompletetarget" , this.gameObject));
		}
	}
	
	void playques()
	{
			Soundcon.canplay = true;
			Soundcon.playques();
	}
	
	public void quesblockin(int i)
	{
					// Slides one block 1500 units right while it turns -1800 degrees on z (five
					// turns) in one second.
					iTween.MoveTo(quespic[i].gameObject,iTween.Hash("x",quespic[i].position.x+1500 ,"time",1,"easeType",iTween.EaseType.linear));
					iTween.RotateTo(quespic[i].gameObject,iTween.Hash("z",-1800 ,"time",1,"easeType",iTween.EaseType.linear));
	}
	
	public void quesblockallin()
	{
		Soundcon.playUIsound("SFX_Qin");
		
		int totalnum = G4_MainGame.quesarray.Count;

		// Serves as a one-second timer whose oncomplete, inover, stops the entry sound effect when
		// the blocks land.
		iTween.RotateTo(this.gameObject,iTween.Hash("time",1,"oncomplete","inover","oncompletetarget",this.gameObject));

		for( int i = 0 ; i < totalnum ; i ++ ){
				iTween.MoveTo(quespic[i].gameObject,iTween.Hash("x",quespic[i].position.x+1500 ,"time",1,"easeType",iTween.EaseType.linear));
				iTween.RotateTo(quespic[i].gameObject,iTween.Hash("z",-1800 ,"time",1,"easeType",iTween.EaseType.linear));
		}
	}
	
	void inover(){
		
		Soundcon.UIsoundsource.Stop();
	}
	
	public void quesblockallout()
	{
		int totalnum = G4_MainGame.quesarray.Count;

		for( int i = 0 ; i < totalnum ; i ++ ){
				iTween.MoveTo(quespic[i].gameObject,iTween.Hash("y",-600 ,"time",1,"easeType",iTween.EaseType.linear));
		}
		iTween.MoveTo(voiceblock,iTween.Hash("y",-600 ,"time",1,"easeType",iTween.EaseType.linear));
	}
	
	public void setquesinit()
	{
		int totalnum = G4_MainGame.quesarray.Count;
		
		for( int i = 0 ; i < totalnum ; i ++ ){
			// Blocks are spaced 126 apart and start 1500 left of their centred spot. With 3
			// blocks, x is -1626, -1500 and -1374, and the +1500 move in quesblockallin leaves
			// them at -126, 0 and 126.
			quespic[i].position = new Vector3(-63*(totalnum -1)+126*i-1500,-325,quespic[i].position.z);
		}
		
		// Starts 1500 left of centre to match voiceblockin, which moves it to x 0.
		voiceblock.transform.position = new Vector3(-1500,-325 ,voiceblock.transform.position.z);
	}
	
	public void voiceblockin()
	{
		Soundcon.playUIsound("SFX_Qin");
		iTween.MoveTo(voiceblock,iTween.Hash("x",0 ,"time",1,"easeType",iTween.EaseType.linear));
		iTween.RotateTo(voiceblock,iTween.Hash("z",-1800 ,"time",1,"easeType",iTween.EaseType.linear,"oncomplete","inover","oncompletetarget",this.gameObject));
	}
}

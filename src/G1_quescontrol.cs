/*
 * Sets up and animates the question blocks. setquesblocktexture fills them from G1_MainGame's
 * current question and the bundle objects in G1_loadassetbundle.mResources, and setquesinit parks
 * them off screen. The block-in methods then slide and spin them into view, stopping the UI sound
 * when they land, and quesblockallout drops every block and the voice block to y -600.
 */
using UnityEngine;
using LitJson;
using System;
public class G1_quescontrol : MonoBehaviour {
	//public data
	public Transform[] quespic;
	public Renderer[] quesren;
	public UILabel questip;
	public G1_loadassetbundle Assetresource;
	public G1_soundcontrol Soundcon;
	public GameObject voiceblock;
	public UILabel questxt;
	
	// Use this for initialization
	void Start () {
	}
	
	//public method
	public void setquesblocktexture(){
		
		string ansone;
		int idx;
		// qtype P shows one picture per entry, S loads the first entry as the question sound, and
		// anything else shows the first entry as text.
		if(G1_MainGame.qtype=="P"){
			questxt.text=string.Empty;
		for(int i=0;i<G1_MainGame.quesarray.Count;i++){
			ansone=(string)G1_MainGame.quesarray[i];
			idx = ansone.IndexOf(".jpg");
			// The key is the file name up to .jpg, matching how G1_loadassetbundle stored it;
			// quesren needs one renderer per entry.
			quesren[i].material.SetTexture(0,Assetresource.mResources[ansone.Substring(0,idx)]as Texture2D);
		}
		}else if(G1_MainGame.qtype=="S"){
			questxt.text=string.Empty;
			ansone=(string)G1_MainGame.quesarray[0];
			idx = ansone.IndexOf(".mp3");
			Debug.Log(ansone.Substring(0,idx)+"...............................");
			Soundcon.quessound=Assetresource.mResources[ansone.Substring(0,idx)] as AudioClip;
		}else{
			questxt.text=(string)G1_MainGame.quesarray[0];
		}
		ansone=G1_MainGame.questipsound;
		idx = ansone.IndexOf(".mp3");
		Soundcon.questip=Assetresource.mResources[ansone.Substring(0,idx)] as AudioClip;
		questip.text="题目说明:"+G1_MainGame.questip;
	}
	
	public void quesblockin(int i){
		iTween.MoveTo(quespic[i].gameObject,iTween.Hash("x",quespic[i].position.x+1500,
													"time",1,
													"easeType",iTween.EaseType.linear
													));
		iTween.RotateTo(quespic[i].gameObject,iTween.Hash("z",-1800,
												"time",1,
												"easeType",iTween.EaseType.linear,
												"oncomplete","quesinover","oncompletetarget",gameObject
												));
	}
	
	public void quesblockallout(){
		int count=G1_MainGame.quesarray.Count;
		for(int i=0;i<count;i++){
			iTween.MoveTo(quespic[i].gameObject,iTween.Hash ("y",-600,
													"time",1,
													"easeType",iTween.EaseType.linear
													));
		}
		iTween.MoveTo(voiceblock,iTween.Hash ("y",-600,
													"time",1,
													"easeType",iTween.EaseType.linear
													));
	}
	
	public void setquestip(int i){
	}
	
	public void setquesinit(){
		int count=G1_MainGame.quesarray.Count;
		for(int i=0;i<count;i++){
			// Blocks are spaced 126 apart and centred on x -1500: with three blocks x is -1626,
			// -1500 and -1374, and the +1500 slide in quesblockin centres them on 0.
			quespic[i].position=new Vector3(0-(55*(count-1)+8*(count-1)-126*i)-1500,-325,quespic[i].position.z);
		}
		voiceblock.transform.position=new Vector3(-1500,-325,voiceblock.transform.position.z);
	}
	
	public void voiceblockin(){
		iTween.MoveTo(voiceblock,iTween.Hash("x",0,
													"time",1,
													"easeType",iTween.EaseType.linear
													));
		iTween.RotateTo(voiceblock,iTween.Hash("z",-1800,
												"time",1,
												"easeType",iTween.EaseType.linear,
												"oncomplete","quesinover","oncompletetarget",gameObject
												));
	}
	//private method
	private void quesinover(){
		// Reached by name as the iTween oncomplete callback when a block-in ends.
		Soundcon.UIsoundsource.Stop();
	}
}

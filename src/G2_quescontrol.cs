/*
 * Fills the question area from the static question data in G2_MainGame, choosing by qtype: "P"
 * puts one texture on each block, "S" loads the question sound clip, and any other type shows the
 * first entry as text. The tip sound and tip text are loaded for every type. The rest moves the
 * bar and blocks with iTween. When the bar arrives, barinover closes the mask and plays the tip;
 * for a sound question it then waits the tip clip's length before playing the question.
 * setquesinit places the blocks off screen, so it should run before they slide in.
 */
using UnityEngine;

public class G2_quescontrol : MonoBehaviour {

	public Transform[] quespic;
	public Renderer[] quesren;
	public UILabel questip;
	public GameObject quesbar;
	public GameObject voiceblock;
	public G2_soundcontrol Soundcon;
	public G2_loadassetbundle Assetresource;
	public UILabel questxt;
	
	public void setquesblocktexture ()
	{
		if(G2_MainGame.qtype == "P"){
			questxt.text = string.Empty;
			for(int i=0;i<G2_MainGame.quesarray.Count;i++){
				string mtlname = (string)G2_MainGame.quesarray[i];
				// The resource key is the file name cut at ".jpg"; each entry must contain it,
				// since IndexOf gives -1 otherwise and Substring then throws.
				int sindex = mtlname.IndexOf(".jpg");
				Debug.Log(mtlname);
				// Renderers are matched to entries by index, so quesren needs at least as many
				// slots as quesarray has entries.
				quesren[i].material.SetTexture(0,Assetresource.mResources[mtlname.Substring(0,sindex)] as Texture2D);
			}
		}else if(G2_MainGame.qtype == "S"){
			questxt.text = string.Empty;
			string soundname = (string)G2_MainGame.quesarray[0];
			int sindex = soundname.IndexOf(".mp3");
			Debug.Log(soundname.Substring(0,sindex) + "...............................");
			// Only the first entry is used for a sound question.
			Soundcon.quessound = Assetresource.mResources[soundname.Substring(0,sindex)] as AudioClip;
		}else {
			questxt.gameObject.SetActive(true);
			questxt.text = (string)G2_MainGame.quesarray[0];
		}
		
		string ipsoundname = G2_MainGame.questipsound;
		int ipsindex = ipsoundname.IndexOf(".mp3");
		// The tip sound is loaded after the if-chain, so it is needed for every question type.
		Soundcon.questip = Assetresource.mResources[ipsoundname.Substring(0,ipsindex)] as AudioClip;
		
		questip.text = "题目说明:"+G2_MainGame.questip;
	}
	
	public void quesbarin ()
	{
		iTween.MoveTo(quesbar, iTween.Hash("y", -295, "time", 1, "easeType", iTween.EaseType.linear, "oncomplete", "barinover","oncompletetarget",gameObject));
	}
	
	public void quesbarout ()
	{
		iTween.MoveTo(quesbar, iTween.Hash("y", -600, "time", 1, "easeType", iTween.EaseType.linear));
	}
	
	void barinover ()
	{
		G2_MainGame.Maingameobject.GetComponent<G2_MainGame>().closemask();
		Soundcon.canplay = true;
		Soundcon.playquestip();
		if(G2_MainGame.qtype == "S"){
			// canplay stays false during the wait, so playques or playquestip calls from buttons
			// do nothing until playques sets it back to true.
			Soundcon.canplay = false;
			// No target rotation is given, so this RotateTo works only as a timer lasting as long
			// as the tip clip and then calls playques.
			iTween.RotateTo(gameObject,iTween.Hash("time",Soundcon.questip.length,"oncomplete","playques","oncompletetarget",gameObject));
		}
	}
	
	void playques ()
	{
		Soundcon.canplay = true;
		Soundcon.playques();
	}
	
	public void quesblockin (int i)
	{
		iTween.MoveTo(quespic[i].gameObject, iTween.Hash("x", quespic[i].position.x+1500, "time", 1, "easeType", iTween.EaseType.linear));
		iTween.RotateTo(quespic[i].gameObject, iTween.Hash("z", -1800, "time", 1, "easeType", iTween.EaseType.linear));
	}
	
	public void quesblockallin ()
	{
		Soundcon.playUIsound("SFX_Qin");
		int i = G2_MainGame.quesarray.Count;
		// This is another timing-only RotateTo: after 1 second, the slide time, inover stops the
		// UI effect.
		iTween.RotateTo(this.gameObject,iTween.Hash("time",1,"oncomplete","inover","oncompletetarget",gameObject));
		for(int j=0;j<i;j++){
			iTween.MoveTo(quespic[j].gameObject, iTween.Hash("x", quespic[j].position.x+1500, "time", 1, "easeType", iTween.EaseType.linear));
			iTween.RotateTo(quespic[j].gameObject, iTween.Hash("z", -1800, "time", 1, "easeType", iTween.EaseType.linear));
		}
	}
	
	void inover ()
	{
		Soundcon.UIsoundsource.Stop();
	}
	
	public void quesblockallout ()
	{
		int i = G2_MainGame.quesarray.Count;
		for(int j=0;j<i;j++)
			iTween.MoveTo(quespic[j].gameObject, iTween.Hash("y", -600, "time", 1, "easeType", iTween.EaseType.linear));

		iTween.MoveTo(voiceblock, iTween.Hash("y", -600, "time", 1, "easeType", iTween.EaseType.linear));
	}
	
	public void setquesinit ()
	{
		int i = G2_MainGame.quesarray.Count;
		for(int j=0;j<i;j++)
			quespic[j].position = new Vector3(0-(55*(i-1)+8*(i-1))+126*j-1500,-325,quespic[j].position.z);

		// The voice block starts at the same off-screen spot, and voiceblockin moves it to x = 0.
		voiceblock.transform.position = new Vector3(-1500,-325,voiceblock.transform.position.z);
	}
	
	public void voiceblockin ()
	{
		Soundcon.playUIsound("SFX_Qin");
		iTween.MoveTo(voiceblock, iTween.Hash("x", 0, "time", 1, "easeType", iTween.EaseType.linear));
		iTween.RotateTo(voiceblock, iTween.Hash("z", -1800, "time", 1, "easeType", iTween.EaseType.linear,"oncomplete","inover","oncompletetarget",gameObject));
	}
}

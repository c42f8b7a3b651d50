/*
 * Loads an LWF animation in Awake and places it at (-1500, -325, 0). Start, which relies on that
 * load, attaches the voice movie in a stopped state. voiceplay and voicestop start and stop it.
 */
using LWF;



public class G2_Soundboardani : LWFObject
{
	
	private Movie voiceani;

	
	void Awake () {

		SetLoader(null,null,null);
		
		Load("FreeGames/UI_unity/UI_unity", "FreeGames/UI_unity/", "", 0f, 1f, 0, null, true,null,null,null,null,null,null);

		transform.position = new UnityEngine.Vector3 (-1500,-325,0);

	}

	void Start(){
		voiceani = lwf.rootMovie.AttachMovie ("UI_voiceani", "UI_voiceani", -1, false, null, null, null, null, null, null);
		voiceani.Stop ();
	}

	//对外接口
	public void voiceplay(){
		voiceani.Play ();
	}
	
	public void voicestop(){
		voiceani.Stop ();
	}


	
}

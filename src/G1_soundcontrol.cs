/*
 * Plays the game's sounds on separate AudioSources and keeps the UI in step. The question sound
 * and the tip sound stop each other. Update swaps the red and yellow tip buttons to match the
 * tip's playing state and stops the soundboard animation once the question sound ends. Named
 * effects are looked up in AllClip.
 */
using UnityEngine;

public class G1_soundcontrol : MonoBehaviour {
	//public data
	public AudioSource UIsoundsource;
	public AudioSource TAsoundsource;
	public AudioSource Monsoundsource;
	public AudioSource musicsource;
	public AudioSource quessource;
	public AudioSource questipsource;
	public G1_Soundboardani SBcon;
	public AudioClip G1bgmusic;
	public AudioClip[] AllClip;
	public AudioClip questip;
	public AudioClip quessound;
	public bool canplay=true;
	public GameObject btnred;
	public GameObject btnyellow;


	// Use this for initialization
	void Start () {
		if(BackgroundMusicController.IsOff){
			musicsource.volume = 0;
		}else{
			musicsource.volume = 0.5f;
		}
	}
	
	//public method
	public void playques(){
		// canplay gates both playques and playquestip; while it is false they do nothing.
		if(canplay){
		quessource.clip=quessound;
		quessource.Play();
		SBcon.voiceplay();
		questipsource.Stop();
		}
	}
	
	public void playquestip(){
		if(canplay){
		questipsource.clip=questip;
		questipsource.Play();
		btnred.SetActive(false);
		btnyellow.SetActive(true);
		quessource.Stop();
		SBcon.voicestop();
		}
	}
	
	void Update(){
		if(questipsource.clip!=null){
			if(!questipsource.isPlaying){
				btnred.SetActive(true);
				btnyellow.SetActive(false);
			}else{
				btnred.SetActive(false);
				btnyellow.SetActive(true);
			}
		}
		
		if(quessource.clip!=null){
		// The animation is only stopped while the source still holds the question clip, compared
		// by name.
		if((quessound!=null)&&((quessource.clip).name==quessound.name)){
			if(!quessource.isPlaying){
				SBcon.voicestop();
			}
		}
		}
	}

	public void playTAsound(string clipname)
	{
		int clipindex = Findclip (clipname);
		// Findclip returns AllClip.Length + 2 when no clip matches, which fails this test, so an
		// unknown name plays nothing.
		if (clipindex < AllClip.Length + 2) {
			TAsoundsource.clip = AllClip [clipindex];
			TAsoundsource.Play ();
		}
	}
	
	public void playMonkeysound(string clipname)
	{
		int clipindex = Findclip (clipname);
		if (clipindex < AllClip.Length + 2) {
			Monsoundsource.clip = AllClip [clipindex];
			Monsoundsource.Play ();
		}
	}
	
	public void playUIsound(string clipname)
	{
		int clipindex = Findclip (clipname);
		if (clipindex < AllClip.Length + 2) {
			UIsoundsource.clip = AllClip [clipindex];
			UIsoundsource.Play ();
		}
	}
	
	//private method
	private int Findclip(string clipname)
	{
		for (int i=0; i<AllClip.Length; i++) {
			if(AllClip[i].name==clipname)
			{
				return i;
			}
		}
		return AllClip.Length + 2;
	}
}

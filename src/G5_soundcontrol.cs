/*
 * Plays background music, question and tip sounds, and named effect clips on separate audio
 * sources. canplay gates the question and tip players, each of which stops the other. Update keeps
 * the red and yellow buttons matched to whether the tip is playing, and stops the sound-board
 * animation once the question sound ends.
 */
using UnityEngine;

public class G5_soundcontrol : MonoBehaviour {
	
	public AudioSource TAsoundsource;
	public AudioSource UIsoundsource;
	public AudioSource Monsoundsource;
	public AudioClip[] AllClip;
	public AudioSource soundsource;
	public AudioSource musicsource;
	public AudioSource quessource;
	public AudioSource questipsource;
	
	public bool canplay;
	
	public G5_Soundboardani SBcon;
	
	public AudioClip questip;
	public AudioClip quessound;
	public AudioClip bgmusic;
	public GameObject btnred;
	public GameObject btnyellow;
	
	void Start () {
		musicsource.clip = bgmusic;
		
		// Music is muted when the global background-music setting is off.
		if (BackgroundMusicController.IsOff) {
			musicsource.volume = 0;
		} else {
			musicsource.volume = 0.5f;
		}
	}
	
	public void playques(){
		if (canplay) {
			quessource.clip = quessound;
			quessource.Play();
			SBcon.voiceplay();
			questipsource.Stop();
		}
		
	}
	
	
	
	public void playquestip(){
		if (canplay) {
			questipsource.clip = questip;			
			questipsource.Play();
			btnred.SetActive(false);
			btnyellow.SetActive(true);
			quessource.Stop();
			SBcon.voicestop();
		}
	}
	
	void Update () {
		if (questipsource.clip != null) {
			if (questipsource.isPlaying) {
				btnred.SetActive(false);
				btnyellow.SetActive(true);
			}
			else{
				btnred.SetActive(true);
				btnyellow.SetActive(false);
			}
		}
		if (quessource.clip != null && quessound!= null) {
			// Stops the sound-board animation each frame while the question clip is loaded but not
			// playing.
			if (quessource.clip.name == quessound.name && !quessource.isPlaying) {
				SBcon.voicestop();
			}
		}
	}
	public void playTAsound(string clipname){
		int clipnum = Findclip (clipname);
		// Findclip returns AllClip.Length + 2 for an unknown name, which fails this check; with 10
		// clips a missing name gives 12, so nothing plays.
		if (clipnum < AllClip.Length + 2) {
			TAsoundsource.clip = AllClip[clipnum];
			TAsoundsource.Play();
		}
	}
	
	public void playMonkeysound(string clipname){
		int clipnum = Findclip (clipname);
		if (clipnum < AllClip.Length + 2) {
			Monsoundsource.clip = AllClip[clipnum];
			Monsoundsource.Play();
		}
	}
	public void playUIsound(string clipname){
		int clipnum = Findclip (clipname);
		
		if (clipnum < AllClip.Length + 2) {
			UIsoundsource.clip = AllClip[clipnum];
			UIsoundsource.Play();
		}
	}
	
	int Findclip(string clipname){
		for (int i = 0; i < AllClip.Length; i++) {
			
			
			if (AllClip[i].name == clipname) {
				
				return i;
				
			}
		}
		return AllClip.Length + 2;
	}
	
}
